stand-in file
