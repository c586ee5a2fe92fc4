# make: builds the OPC stand-in (stubs/) into the site's Bin folder
# make test: builds and runs the tests; make run: builds and serves the site
BIN = src/Bin

all: $(BIN)/Opc.dll

$(BIN)/Opc.dll: stubs/*.cs
	mkdir -p $(BIN)
	mcs -target:library -r:System.Xml.Linq -out:$@ stubs/*.cs

test: all
	dotnet test tests

run: all
	bash start.sh

.PHONY: all test run
